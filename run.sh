#!/usr/bin/env bash
# Build, host and test the site: ./run.sh setup|start|stop|test (see README.md).
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
PORT=${EMS_PORT:-8080}
RUN=${EMS_RUN_DIR:-/tmp/ems-run-$PORT}
FCGI_PORT=${EMS_FCGI_PORT:-9000}
URL=http://127.0.0.1:$PORT
PKGS="mono-devel mono-fastcgi-server4 nginx-light postgresql libgdiplus libmono-system-web4.0-cil
 libmono-system-web-extensions4.0-cil libmono-system-drawing4.0-cil"
pg() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qX "$@"; }

setup() {
  if ! dpkg -s $PKGS >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $PKGS
  fi
  pg_ctlcluster 15 main status >/dev/null || pg_ctlcluster 15 main start
  [ "$(pg -tAc "select 1 from pg_roles where rolname = 'ems'")" = 1 ] ||
    pg -c "create role ems login password 'ems'"
  pg -c "drop database if exists ems with (force)" -c "create database ems owner ems"
  for f in db/schema.sql db/seed.sql; do
    PGPASSWORD=ems psql -h 127.0.0.1 -U ems -d ems -v ON_ERROR_STOP=1 -qX -f "$f"
  done
  dotnet build src -c Release -nologo -v q
}

stop() {
  for p in nginx fastcgi; do
    if [ -f "$RUN/$p.pid" ]; then
      kill "$(cat "$RUN/$p.pid")" 2>/dev/null || true
      rm -f "$RUN/$p.pid"
    fi
  done
  for _ in $(seq 50); do  # until the FastCGI port is free again
    (exec 3<>/dev/tcp/127.0.0.1/$FCGI_PORT) 2>/dev/null || break
    sleep 0.2
  done
}

start() {
  stop
  setup
  mkdir -p "$RUN"
  MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:$FCGI_PORT \
    >"$RUN/fastcgi.log" 2>&1 &
  echo $! >"$RUN/fastcgi.pid"
  cat >"$RUN/nginx.conf" <<EOF
pid $RUN/nginx.pid;
events {}
http {
  access_log off;
  client_max_body_size 64m;
  client_body_temp_path $RUN/body;
  server {
    listen 127.0.0.1:$PORT;
    root $ROOT/src;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_read_timeout 600s;
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
EOF
  nginx -p "$RUN" -e "$RUN/nginx.log" -c "$RUN/nginx.conf"
  echo "Waiting for the site (Mono compiles the pages on first request)..."
  for _ in $(seq 60); do
    if curl -fs -o /dev/null --max-time 120 "$URL/LogIn.aspx"; then
      echo "Site: $URL/LogIn.aspx"
      return
    fi
    sleep 2
  done
  tail -n 50 "$RUN/fastcgi.log" "$RUN/nginx.log" >&2
  return 1
}

case "${1:-}" in
  setup) setup ;;
  start) start ;;
  stop) stop ;;
  test)
    trap stop EXIT
    start
    EMS_BASE_URL=$URL dotnet test tests ;;
  *) echo "usage: $0 setup|start|stop|test" >&2; exit 2 ;;
esac
