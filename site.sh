#!/usr/bin/env bash
# PublicBlog: bash site.sh start | stop | test
set -u
ROOT=$(cd "$(dirname "$0")" && pwd)
. "$ROOT/site.env"
RUN=$ROOT/.run
WEB=$ROOT/PublicBlog
PGBIN=$(dirname "$(readlink -f "$(command -v initdb || ls /usr/lib/postgresql/*/bin/initdb | tail -n 1)")")
SITE=http://127.0.0.1:$SITE_PORT

build() {
  [ -d "$WEB/node_modules" ] || (cd "$WEB" && npm install --no-audit --no-fund) || return 1
  dotnet build "$ROOT/PublicBlog.slnx" -nologo -v q || return 1
}

background() { # name command...: starts a command, records its process id
  local name=$1; shift
  "$@" > "$RUN/$name.log" 2>&1 &
  echo $! > "$RUN/$name.pid"
}

start() {
  # PostgreSQL's folder, where the postgres user can reach it wherever the checkout lies
  PG=/tmp/publicblog-pg-$(echo "$RUN" | md5sum | cut -c1-8)
  [ -f "$WEB/bin/PublicBlog.dll" ] || build || return 1
  mkdir -p "$RUN/tmp" "$PG" "$WEB/App_Data"
  chown "$PG_USER" "$PG"
  if [ ! -d "$PG/data" ]; then
    runuser -u "$PG_USER" -- "$PGBIN/initdb" -D "$PG/data" -A trust -U "$PG_USER" > "$RUN/initdb.log" || return 1
  fi
  runuser -u "$PG_USER" -- "$PGBIN/pg_ctl" -D "$PG/data" -l "$PG/postgres.log" -w \
    -o "-p $PG_PORT -k $PG -c listen_addresses=127.0.0.1" start > /dev/null || return 1
  background smtp /usr/bin/python3 -m aiosmtpd -n -l "127.0.0.1:$SMTP_PORT" -c aiosmtpd.handlers.Mailbox "$RUN/mail"
  background translator /usr/bin/python3 "$ROOT/stubs/translator/server.py" "$TRANSLATOR_PORT"
  background fastcgi fastcgi-mono-server4 "/applications=/:$WEB" "/socket=tcp:127.0.0.1:$FCGI_PORT"
  sed -e "s#@RUN@#$RUN#g" -e "s#@WEBROOT@#$WEB#g" -e "s#@SITE_PORT@#$SITE_PORT#g" -e "s#@FCGI_PORT@#$FCGI_PORT#g" \
    "$ROOT/host/nginx.conf" > "$RUN/nginx.conf"
  background nginx nginx -p "$RUN" -c "$RUN/nginx.conf"
  for _ in $(seq 1 120); do
    curl -sf -o /dev/null -m 120 "$SITE/Pages/About" && { echo "PublicBlog: $SITE/"; return 0; }
    sleep 1
  done
  echo "the site did not answer; see $RUN/*.log" >&2
  return 1
}

stop() {
  PG=/tmp/publicblog-pg-$(echo "$RUN" | md5sum | cut -c1-8)
  for name in nginx fastcgi translator smtp; do
    [ -f "$RUN/$name.pid" ] && kill "$(cat "$RUN/$name.pid")" 2> /dev/null
    rm -f "$RUN/$name.pid"
  done
  [ -f "$PG/data/postmaster.pid" ] && runuser -u "$PG_USER" -- "$PGBIN/pg_ctl" -D "$PG/data" -w stop > /dev/null
  return 0
}

case "${1:-}" in
  start) start ;;
  stop) stop ;;
  test) # on a fresh database and mail folder of its own
    RUN=$ROOT/.run/test
    stop
    rm -rf "$RUN" "$PG"
    build && start || { stop; exit 1; }
    SITE_URL=$SITE MAIL_DIR=$RUN/mail/new WEB_ROOT=$WEB PG_PORT=$PG_PORT \
      dotnet test "$ROOT/tests/PublicBlog.Tests/PublicBlog.Tests.csproj" --no-build -nologo | tee "$RUN/test.log"
    status=${PIPESTATUS[0]}
    sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\).*/\2 passed, \1 failed/p' "$RUN/test.log"
    stop
    exit $status ;;
  *) echo "usage: bash site.sh start|stop|test" >&2; exit 2 ;;
esac
